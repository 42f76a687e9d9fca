CREATE TABLE pages (id int PRIMARY KEY, title nvarchar(250), body ntext);
INSERT INTO pages (id, title, body) VALUES (1, 'Home', 'Welcome');
